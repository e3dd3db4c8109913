/*
 * Collects fixed-layout helper routines for wizard pages and a grid control that work on raw
 * native objects through byte offsets, so each offset must match the layout the other routines
 * assume. Factory functions allocate a block of a set size, run a constructor routine on it, and
 * release the block through ___CxxCallUnwindDelDtor if that routine throws. COM helpers build
 * string and variant payloads and raise a COM error on failed allocation or a wrong variant type.
 * Grid cell, range and control routines read and write the same offsets, for example row and
 * column counts at 268 and 276, which are shared by range checks, selection and redraw. Keyboard
 * and focus handlers in the combo edit and in-place list either forward keys to a parent window or
 * hand them to eyl.
 */
#region using

using System.Net.Mail;
using System.Runtime.InteropServices;

#endregion

namespace ConfigWiz
{
    //============================================================================
    //                                Module 1
    //============================================================================
    internal partial class Module1
    {
        #region Methods

        static internal unsafe AFX_MSGMAP* SqlUserSelectPageGetMessageMap(CWizPageSqlUserSelect* pThis)
        {
            return dyw();
        }

        /// <summary>
        /// Allocates 232 bytes and constructs the page in place with dzf; a null allocation yields
        /// a null result without calling dzf.
        /// </summary>
        static internal unsafe CObject* CreateStandbySelectPage()
        {
            CWizPageStandbySelect* page = (CWizPageStandbySelect*)@new(232u);
            bool constructed = false;
            CWizPageStandbySelect* result;
            // The flag is set only after construction returns, so the finally block frees the raw
            // block only when dzf threw.
            try
            {
                result = page != null ? dzf(page) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                }
            }
            return (CObject*)result;
        }

        static internal unsafe CRuntimeClass* dzd()
        {
            return cae();
        }

        static internal unsafe char** dzp(_bstr_t* pThis)
        {
            // Creates the data block lazily on first access, so an empty _bstr_t gains a block
            // holding a null string and no copy is made.
            if (*(_bstr_t.Data_t**)pThis == null)
            {
                _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
                bool constructed = false;
                _bstr_t.Data_t* initialized;
                try
                {
                    // ckb with a null string and fCopy false stores null at offset 0 and sets the
                    // two counters.
                    initialized = data != null ? ckb(data, null, false) : null;
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        delete((void*)data);
                    }
                }
                *(_bstr_t.Data_t**)pThis = initialized;
                if (initialized == null)
                {
                    _com_issue_error(unchecked((int)0x8007000E));
                }
            }
            // ckb keeps the string pointer at offset 0 of the data block, so the block's address
            // doubles as the address of that string field.
            return (char**)*(_bstr_t.Data_t**)pThis;
        }

        /// <summary>
        /// Starts the int at offset 4 at 0 and the int at 8 at 1, then either duplicates bstr or
        /// adopts the pointer as is.
        /// </summary>
        static internal unsafe _bstr_t.Data_t* ckb(_bstr_t.Data_t* pThis, char* bstr, [MarshalAs(UnmanagedType.U1)] bool fCopy)
        {
            *(int*)((byte*)pThis + 4) = 0;
            *(int*)((byte*)pThis + 8) = 1;
            // When copying, SysAllocStringByteLen copies exactly SysStringByteLen bytes, so
            // embedded nulls survive; a null bstr is always adopted, never copied.
            if (fCopy && bstr != null)
            {
                char* value = SysAllocStringByteLen
                        ((sbyte*)bstr, SysStringByteLen(bstr));
                *(char**)pThis = value;
                if (value == null)
                {
                    _com_issue_error(unchecked((int)0x8007000E));
                }
            }
            else
            {
                *(char**)pThis = bstr;
            }
            return (pThis);
        }

        static internal unsafe _variant_t* dzq(_variant_t* pThis, int lSrc, ushort vtSrc)
        {
            const ushort vtI4 = 3;
            const ushort vtError = 10;
            const ushort vtBool = 11;

            // Any type other than the three constants raises a COM error before the variant is
            // touched.
            if (vtSrc != vtI4 && vtSrc != vtError && vtSrc != vtBool)
            {
                _com_issue_error(unchecked((int)0x80070057));
            }

            // The type goes in the first 16 bits and the payload at offset 8; error and I4 keep
            // the full 32-bit value.
            if (vtSrc == vtError)
            {
                *(ushort*)pThis = vtError;
                *(int*)((byte*)pThis + 8) = lSrc;
            }
            else if (vtSrc == vtBool)
            {
                *(ushort*)pThis = vtBool;
                *(short*)((byte*)pThis + 8) = (lSrc != 0) ? (short)-1 : (short)0;
            }
            else
            {
                *(ushort*)pThis = vtI4;
                *(int*)((byte*)pThis + 8) = lSrc;
            }
            return pThis;
        }

        static internal unsafe CObject* CreateVelvodexServerPage()
        {
            // Same allocate, construct, free-on-throw pattern as the other factories, here 424
            // bytes constructed by dzu.
            CWizPageVelvodexServer* page = (CWizPageVelvodexServer*)@new(424u);
            bool constructed = false;
            CWizPageVelvodexServer* result;
            try
            {
                result = page != null ? dzu(page) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                }
            }
            return (CObject*)result;
        }

        static internal unsafe CRuntimeClass* dzs()
        {
            return cae();
        }

        /// <summary>
        /// Runs byp on the object viewed as cz and returns the same pointer, so it can be used in
        /// construction chains.
        /// </summary>
        static internal unsafe CWizPageVelvodexServer.dt* dzw(
                                                 CWizPageVelvodexServer.dt* pThis)
        {
            byp((cz*)pThis);
            return pThis;
        }

        static internal unsafe void dzx(CWizPageVelvodexServer.dt* pThis)
        {
            byq((cz*)pThis);
        }

        static internal unsafe AFX_MSGMAP* VelvodexServerPageGetMessageMap(CWizPageVelvodexServer* pThis)
        {
            return eab();
        }

        static internal unsafe CObject* CreateVoiceMailPage()
        {
            // Allocates 260 bytes and constructs with eaq; the block is released only if eaq
            // throws.
            CWizPageVoiceMail* page = (CWizPageVoiceMail*)@new(260u);
            bool constructed = false;
            CWizPageVoiceMail* result;
            try
            {
                result = page != null ? eaq(page) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                }
            }
            return (CObject*)result;
        }

        static internal unsafe CRuntimeClass* ean()
        {
            return cae();
        }

        /// <summary>
        /// Reads the default port of a freshly constructed SmtpClient into bhz; the using block
        /// disposes the client right away.
        /// </summary>
        static internal void eap()
        {
            using (SmtpClient client = new SmtpClient())
            {
                bhz = client.Port;
            }
        }

        static internal unsafe AFX_MSGMAP* VoiceMailPageGetMessageMap(CWizPageVoiceMail* pThis)
        {
            return eav();
        }

        /// <summary>
        /// Calls evg on the page with 1, then passes the same int at offset 248 to euq for each of
        /// the child windows with IDs 212, 210, 213 and 211.
        /// </summary>
        static internal unsafe void eba(CWizPageVoiceMail* pThis)
        {
            evg((CWnd*)pThis, 1);

            euq(esk((CWnd*)pThis, 212), *(int*)((byte*)pThis + 248));

            euq(esk((CWnd*)pThis, 210), *(int*)((byte*)pThis + 248));

            euq(esk((CWnd*)pThis, 213), *(int*)((byte*)pThis + 248));

            euq(esk((CWnd*)pThis, 211), *(int*)((byte*)pThis + 248));
        }

        /// <summary>
        /// Clears the byte flag at offset 256 before delegating to cam; ebh sets the same flag to
        /// 1, so the two routines toggle shared page state.
        /// </summary>
        static internal unsafe int ebe(CWizPageVoiceMail* pThis)
        {
            *(sbyte*)((byte*)pThis + 256) = 0;
            return cam((CConfigWizPage*)pThis);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        static internal unsafe bool ebf(CWizPageVoiceMail* pThis)
        {
            ATL.bw* serverPort = (ATL.bw*)((byte*)pThis + 232);
            if (esx(serverPort))
            {
                return false;
            }

            // The leading-zero test also rejects "0" before parsing, so "0" and "0080" both fail
            // while "8080" parses to 8080 and passes.
            if (ext(serverPort, 0) == '0')
            {
                return false;
            }

            int port = _wtoi(esr(serverPort));
            return (port != 0 && port != int.MinValue && port != int.MaxValue && (port <= 65535));
        }

        static internal unsafe void ebh(CWizPageVoiceMail* pThis)
        {
            *(sbyte*)((byte*)pThis + 256) = 1;
        }

        /// <summary>
        /// Calls caq with 1 on the page before the shared cam step, unlike ebe which only clears a
        /// flag.
        /// </summary>
        static internal unsafe int ebi(CWizPageMobileClientsStandby* pThis)
        {
            caq((CConfigWizPage*)pThis, 1);
            return cam((CConfigWizPage*)pThis);
        }

        static internal unsafe CObject* CreateMobileClientsStandbyPage()
        {
            CWizPageMobileClientsStandby* page = (CWizPageMobileClientsStandby*)@new(256u);
            bool constructed = false;
            CWizPageMobileClientsStandby* result;
            try
            {
                result = page != null ? ebm(page) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                }
            }
            return (CObject*)result;
        }

        static internal unsafe CRuntimeClass* ebk()
        {
            return cae();
        }

        static internal unsafe AFX_MSGMAP* MobileClientsStandbyPageGetMessageMap(CWizPageMobileClientsStandby* pThis)
        {
            return ebt();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        static internal unsafe bool ecc(CWizPageWriteServer* pThis)
        {
            return false;
        }

        static internal unsafe CObject* CreateWriteServerPage()
        {
            CWizPageWriteServer* page = (CWizPageWriteServer*)@new(224u);
            bool constructed = false;
            CWizPageWriteServer* result;
            try
            {
                result = page != null ? ecg(page) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                }
            }
            return (CObject*)result;
        }

        static internal unsafe CRuntimeClass* ece()
        {
            return cae();
        }

        /// <summary>
        /// The state word at offset 4 of a grid cell holds bit flags; this returns the whole word,
        /// while the routines below each mask one bit.
        /// </summary>
        static internal unsafe uint ecr(CGridCellBase* pThis)
        {
            return (uint)((int)*(int*)((byte*)pThis + 4U));
        }

        static internal unsafe int ecs(CGridCellBase* pThis)
        {
            // Each flag reader returns the masked bit itself, not 1, so this one yields 16 when
            // set and callers must test for nonzero.
            return (((int)(*(int*)((byte*)pThis + 4U)) & 1));
        }

        static internal unsafe int ect(CGridCellBase* pThis)
        {
            return (((int)(*(int*)((byte*)pThis + 4U)) & 16));
        }

        static internal unsafe int ecu(CGridCellBase* pThis)
        {
            return (((int)(*(int*)((byte*)pThis + 4U)) & 64));
        }

        static internal unsafe int ecv(CGridCellBase* pThis)
        {
            return (((int)(*(int*)((byte*)pThis + 4U)) & 32));
        }

        static internal unsafe int ecw(CGridCellBase* pThis)
        {
            return (((int)(*(int*)((byte*)pThis + 4U)) & 2));
        }

        static internal unsafe int ecx(CGridCellBase* pThis)
        {
            return (((int)(*(int*)((byte*)pThis + 4U)) & 8));
        }

        static internal unsafe int ecy(CGridCellBase* pThis)
        {
            return (((int)(*(int*)((byte*)pThis + 4U)) & 128));
        }

        static internal unsafe int ecz(CGridCellBase* pThis)
        {
            return (((int)(*(int*)((byte*)pThis + 4U)) & 4));
        }

        /// <summary>
        /// Offset 48 holds a window pointer stored as a 32-bit int; een, eeo, ehi and ehk read or
        /// clear the same slot.
        /// </summary>
        static internal unsafe CWnd* edb(CGridCell* pThis)
        {
            return ((CWnd*)*(int*)((byte*)pThis + 48U));
        }

        /// <summary>
        /// Does nothing with the row and column it receives.
        /// </summary>
        static internal unsafe void edc(CGridCell* pThis, int nRow, int nCol)
        {
        }

        static internal unsafe int ede(CGridCell* pThis)
        {
            return *(int*)((byte*)pThis + 16U);
        }

        static internal unsafe int edf(CGridCell* pThis)
        {
            return *(int*)((byte*)pThis + 12U);
        }

        static internal unsafe CGridCtrl* edg(CGridCell* pThis)
        {
            return ((CGridCtrl*)(*(int*)((byte*)pThis + 44U)));
        }

        static internal unsafe uint edh(CGridCell* pThis)
        {
            return (uint)((int)(*(int*)((byte*)pThis + 24U)));
        }

        static internal unsafe uint edi(CGridCell* pThis)
        {
            return (uint)((int)(*(int*)((byte*)pThis + 28U)));
        }

        static internal unsafe int edj(CGridCell* pThis)
        {
            return (*(int*)((byte*)pThis + 40U));
        }

        /// <summary>
        /// Returns 1 when the pointer at offset 32 is zero, which is the state eef leaves after
        /// freeing it.
        /// </summary>
        static internal unsafe int edk(CGridCell* pThis)
        {
            return ((*(int*)((byte*)pThis + 32U) == 0) ? 1 : 0);
        }

        /// <summary>
        /// Style word at offset 68 of the default cell; edm writes the same slot.
        /// </summary>
        static internal unsafe uint edl(CGridDefaultCell* pThis)
        {
            return (uint)((int)(*(int*)((byte*)pThis + 68U)));
        }

        static internal unsafe void edm(CGridDefaultCell* pThis, uint dwStyle)
        {
            *(int*)((byte*)pThis + 68U) = (int)dwStyle;
        }

        /// <summary>
        /// Width and height sit at offsets 52 and 56; edp and edq set them.
        /// </summary>
        static internal unsafe int edn(CGridDefaultCell* pThis)
        {
            return (*(int*)((byte*)pThis + 52U));
        }

        static internal unsafe int edo(CGridDefaultCell* pThis)
        {
            return (*(int*)((byte*)pThis + 56U));
        }

        static internal unsafe void edp(CGridDefaultCell* pThis, int nWidth)
        {
            *(int*)((byte*)pThis + 52U) = nWidth;
        }

        static internal unsafe void edq(CGridDefaultCell* pThis, int nHeight)
        {
            *(int*)((byte*)pThis + 56U) = nHeight;
        }

        static internal unsafe void edr(CGridDefaultCell* pThis, int lParam)
        {
        }

        static internal unsafe void eds(CGridDefaultCell* pThis, uint nState)
        {
        }

        /// <summary>
        /// Reports the state word at offset 4 with bit 8 forced on, the same bit ecx tests, so a
        /// default cell always appears to have that flag.
        /// </summary>
        static internal unsafe uint edt(CGridDefaultCell* pThis)
        {
            return ((uint)((*(int*)((byte*)pThis + 4U) | 8)));
        }

        static internal unsafe void edu(CGridDefaultCell* pThis, int nRow, int nCol)
        {
        }

        static internal unsafe CObject* CreateGridCell()
        {
            // Allocates 52 bytes and constructs with eec; on a throw the block is freed through
            // the unwind helper.
            CGridCell* cell = (CGridCell*)@new(52u);
            bool constructed = false;
            CGridCell* result;
            try
            {
                result = cell != null ? eec(cell) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)cell);
                }
            }
            return (CObject*)result;
        }

        static internal unsafe CRuntimeClass* edw()
        {
            return Module1.eey();
        }

        static internal unsafe CObject* CreateGridDefaultCell()
        {
            // Allocates 72 bytes for a default cell and constructs with eep, freeing the block
            // only if eep throws.
            CGridDefaultCell* cell = (CGridDefaultCell*)@new(72u);
            bool constructed = false;
            CGridDefaultCell* result;
            try
            {
                result = cell != null ? eep(cell) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)cell);
                }
            }
            return (CObject*)result;
        }

        /// <summary>
        /// Resets a cell: efd clears the state word, ets resets the text at offset 8, and the
        /// remaining fields return to their starting values.
        /// </summary>
        static unsafe internal void eef(CGridCell* pThis)
        {
            efd((CGridCellBase*)pThis);
            ets((ATL.bw*)((byte*)pThis + 8));
            *(int*)((byte*)pThis + 16) = -1;
            *(int*)((byte*)pThis + 12) = 0;
            *(int*)((byte*)pThis + 44) = 0;
            *(int*)((byte*)pThis + 40) = 0;
            *(int*)((byte*)pThis + 48) = 0;
            *(int*)((byte*)pThis + 20) = -1;
            *(int*)((byte*)pThis + 28) = unchecked((int)0xFF000000);
            *(int*)((byte*)pThis + 24) = unchecked((int)0xFF000000);
            *(int*)((byte*)pThis + 36) = -1;
            // The block at offset 32 is deleted before the slot is zeroed, so the field never
            // keeps a freed address and edk then reports 1.
            delete((void*)*(int*)((byte*)pThis + 32));
            *(int*)((byte*)pThis + 32) = 0;
        }

        static unsafe internal void een(CGridCell* pThis)
        {
            // Acts only when a window pointer is stored at offset 48, passing it to epk.
            uint editWnd = (uint)*(int*)((byte*)pThis + 48);
            if (editWnd != 0)
            {
                Module1.epk(editWnd);
            }
        }

        /// <summary>
        /// Clears offsets 40 and 48 without releasing anything they refer to.
        /// </summary>
        static unsafe internal void eeo(CGridCell* pThis)
        {
            *(int*)((byte*)pThis + 40) = 0;
            *(int*)((byte*)pThis + 48) = 0;
        }

        /// <summary>
        /// Returns the pointer stored at offset 32, while eeu returns the address of the font
        /// embedded at offset 60 rather than a stored value.
        /// </summary>
        static unsafe internal tagLOGFONTW* eet(CGridDefaultCell* pThis)
        {
            return ((tagLOGFONTW*)(*(int*)((byte*)pThis + 32U)));
        }

        static unsafe internal CFont* eeu(CGridDefaultCell* pThis)
        {
            return ((CFont*)((byte*)pThis + 60U));
        }

        /// <summary>
        /// Always returns 0 and ignores every argument.
        /// </summary>
        static unsafe internal int eev(CGridCellBase* pThis, int nRow, int nCol, CRect rect, CPoint point, uint nID, uint nChar)
        {
            return 0;
        }

        static unsafe internal void eew(CGridCellBase* pThis)
        {
        }

        static unsafe internal CRuntimeClass* eex()
        {
            return Module1.eyc();
        }

        /// <summary>
        /// Zeroes the flag word at offset 4, clearing every bit the flag readers test.
        /// </summary>
        static unsafe internal void efd(CGridCellBase* pThis)
        {
            *(int*)((byte*)pThis + 4) = 0;
        }

        static unsafe internal void efh(CGridCellBase* pThis)
        {
        }

        static unsafe internal void efi(CGridCellBase* pThis)
        {
        }

        static unsafe internal void efj(CGridCellBase* pThis)
        {
        }

        static unsafe internal void efk(CGridCellBase* pThis, CPoint PointCellRelative)
        {
        }

        static unsafe internal void efl(CGridCellBase* pThis, CPoint PointCellRelative)
        {
        }

        static unsafe internal void efm(CGridCellBase* pThis, CPoint PointCellRelative)
        {
        }

        static unsafe internal void efn(CGridCellBase* pThis, CPoint PointCellRelative)
        {
        }

        /// <summary>
        /// Calls AfxGetModuleState, then sets the standard arrow cursor by loading it with a null
        /// module and the predefined ID; always reports handled with 1.
        /// </summary>
        static unsafe internal int efo(CGridCellBase* pThis)
        {
            const int idcArrow = 32512;
            AfxGetModuleState();
            SetCursor(LoadCursorW(null, (char*)idcArrow));
            return 1;
        }

        static unsafe internal void efp(CGridCellBase* pThis)
        {
        }

        /// <summary>
        /// Accepts any string and returns 1 without reading it.
        /// </summary>
        static unsafe internal int efq(CGridCellBase* pThis, char* str)
        {
            return 1;
        }

        /// <summary>
        /// The device context handle sits at offset 4 of the CDC and of the brush; a null brush
        /// passes a null brush handle to FrameRect.
        /// </summary>
        static unsafe internal void efx(CDC* pThis, tagRECT* lpRect, CBrush* pBrush)
        {
            FrameRect(*(HDC__**)((byte*)pThis + 4), lpRect,
                                ((pBrush == null) ? null : *(HBRUSH__**)((byte*)pBrush + 4)));
        }

        /// <summary>
        /// Same handle extraction as efx, but fills the rectangle instead of framing it.
        /// </summary>
        static unsafe internal void efy(CDC* pThis, tagRECT* lpRect, CBrush* pBrush)
        {
            FillRect(*(HDC__**)((byte*)pThis + 4), lpRect,
                             ((pBrush == null) ? null : *(HBRUSH__**)((byte*)pBrush + 4)));
        }

        static unsafe internal void egb(AFX_EXCEPTION_LINK* pThis)
        {
            AfxTryCleanup();
        }

        /// <summary>
        /// Subtracts the second int from the fourth, which in RECT layout is bottom minus top: top
        /// 10 and bottom 30 give 20.
        /// </summary>
        static unsafe internal int egc(CRect* pThis)
        {
            return (*(int*)((byte*)pThis + 12) - *(int*)((byte*)pThis + 4));
        }

        /// <summary>
        /// Key down and key up messages are translated and dispatched on the spot and reported as
        /// handled, so the usual pre-translation in eym never sees them.
        /// </summary>
        static unsafe internal int egf(CComboEdit* pThis, tagMSG* pMsg)
        {
            const uint wmKeyDown = 256;
            const uint wmKeyUp = 257;
            const uint wmChar = 262;

            uint message = *(uint*)((byte*)pMsg + 4);
            if (message == wmKeyDown || message == wmKeyUp)
            {
                TranslateMessage(pMsg);
                DispatchMessageW(pMsg);
                return 1;
            }

            // A message equal to wmChar (262) is swallowed with 1 and not passed on.
            if (message == wmChar)
                return 1;

            return eym((CWnd*)pThis, pMsg);
        }

        static unsafe internal AFX_MSGMAP* ComboEditGetMessageMap(CComboEdit* pThis)
        {
                return egh();
        }

        /// <summary>
        /// After eyl runs, the parent list is fetched through ehp; when the int at 120 or at 116 on
        /// it is zero, ego is called on that list.
        /// </summary>
        static unsafe internal void egi(CComboEdit* pThis, CWnd* pNewWnd)
        {
            eyl((CWnd*)pThis);
            CInPlaceList* ptr = (CInPlaceList*)ehp((CWnd*)pThis);
            if (ptr == null)
            {
                return;
            }
            if (*(int*)((byte*)ptr + 120U) == 0 || *(int*)((byte*)ptr + 116U) == 0)
            {
                ego(ptr);
            }
        }

        /// <summary>
        /// Navigation keys are 33, 34 and 37 through 40; they are forwarded only while Control is
        /// held and the control ID from eyk is 1001.
        /// </summary>
        static unsafe internal void egj(CComboEdit* pThis, uint nChar, uint nRepCnt, uint nFlags)
        {
            const int vkControl = 17;
            bool isNavigationKey = nChar == 33 || nChar == 34 || (nChar >= 37 && nChar <= 40);

            if (isNavigationKey && GetKeyState(vkControl) < 0 && eyk((CWnd*)pThis) == 1001)
            {
                CWnd* ptr = ehp((CWnd*)pThis);
                if (ptr == null)
                {
                    return;
                }

                // Forwards as message 256 with lParam packing the flags in the high word and the
                // repeat count in the low word: nFlags 1 and nRepCnt 1 give 65537.
                SendMessageW(*(HWND__**)((byte*)ptr + 32), 256u, nChar, (int)nFlags * 65536 + (int)nRepCnt);
            }
            else
            {
                eyl((CWnd*)pThis);
            }
        }

        static unsafe internal void egk(CComboEdit* pThis, uint nChar, uint nRepCnt, uint nFlags)
        {
            CWnd* ptr;
            // Key 27 is forwarded to the parent as message 257 and nothing else runs, even when no
            // parent is found.
            if (nChar == 27)
            {
                ptr = ehp((CWnd*)pThis);
                if (ptr != null)
                {
                    SendMessageW(*(HWND__**)((byte*)ptr + 32), 257u, 27u, (int)nFlags * 65536 + (int)nRepCnt);
                }
                return;
            }

            // Only keys 9 and 13 are forwarded besides 27; all others go to eyl.
            if (nChar != 9 && nChar != 13)
            {
                eyl((CWnd*)pThis);
                return;
            }

            ptr = ehp((CWnd*)pThis);
            if (ptr != null)
            {
                SendMessageW(*(HWND__**)((byte*)ptr + 32), 257u, nChar, (int)nFlags * 65536 + (int)nRepCnt);
            }
        }

        static unsafe internal AFX_MSGMAP* InPlaceListGetMessageMap(CInPlaceList* pThis)
        {
            return egs();
        }

        /// <summary>
        /// Asks the dialog manager for all keys, so keys such as 9 and 13 reach the list's own
        /// handlers.
        /// </summary>
        static unsafe internal uint egt(CInPlaceList* pThis)
        {
            const uint dlgcWantAllKeys = 4u;
            return dlgcWantAllKeys;
        }

        /// <summary>
        /// Sends message 352 to the list's own window with the value from egp as wParam.
        /// </summary>
        static unsafe internal void egu(CInPlaceList* pThis)
        {
            uint value = (uint)egp(pThis);
            SendMessageW(*(HWND__**)((byte*)pThis + 32), 352u, value, 0);
        }

        /// <summary>
        /// Skips ego when focus moves to the list itself or when the two low bits from eyd are not
        /// both set.
        /// </summary>
        static unsafe internal void egw(CInPlaceList* pThis, CWnd* pNewWnd)
        {
            eyl((CWnd*)pThis);
            HWND__* ownHandle = (pThis == null) ? null : *(HWND__**)((byte*)pThis + 32);
            HWND__* newHandle = (pNewWnd == null) ? null : *(HWND__**)((byte*)pNewWnd + 32);
            if (ownHandle == newHandle || (eyd((CWnd*)pThis) & 3u) != 3u)
            {
                return;
            }
            ego(pThis);
        }

        /// <summary>
        /// Navigation keys end the edit when the flag at 264 is set or Control is down; the key is
        /// saved at offset 260 before the parent is notified through etf.
        /// </summary>
        static unsafe internal void egx(CInPlaceList* pThis, uint nChar, uint nRepCnt, uint nFlags)
        {
            const int vkControl = 17;
            bool isNavigationKey = nChar == 33 || nChar == 34 || (nChar >= 37 && nChar <= 40);

            if (isNavigationKey && (*(int*)((byte*)pThis + 264) != 0 || GetKeyState(vkControl) < 0))
            {
                *(int*)((byte*)pThis + 260) = (int)nChar;
                etf(eug(GetParent(*(HWND__**)((byte*)pThis + 32))));
            }
            else
                eyl((CWnd*)pThis);
        }

        /// <summary>
        /// Key 27 first calls esl with the saved text at offset 248, then, like 9 and 13, records
        /// the key and notifies the parent; other keys go to eyl.
        /// </summary>
        static unsafe internal void egy(CInPlaceList* pThis, uint nChar, uint nRepCnt, uint nFlags)
        {
            if (nChar == 27)
            {
                esl((CWnd*)pThis, esr((ATL.bw*)((byte*)pThis + 248U)));
            }
            else if (nChar != 9 && nChar != 13)
            {
                eyl((CWnd*)pThis);
                return;
            }

            *(int*)((byte*)pThis + 260) = (int)nChar;
            etf(eug(GetParent(*(HWND__**)((byte*)pThis + 32))));
        }

        /// <summary>
        /// Returns a null brush for every call.
        /// </summary>
        static unsafe internal HBRUSH__* egz(CInPlaceList* pThis, CDC* pDC, uint nCtlColor)
        {
            return null;
        }

        static unsafe internal CObject* CreateGridCellCombo()
        {
            // Allocates 84 bytes for a combo cell and constructs it with ehe, freeing the block
            // only if ehe throws.
            CGridCellCombo* cell = (CGridCellCombo*)@new(84u);
            bool constructed = false;
            CGridCellCombo* result;
            try
            {
                result = cell != null ? ehe(cell) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)cell);
                }
            }
            return (CObject*)result;
        }

        static unsafe internal CRuntimeClass* ehb()
        {
            return Module1.edx();
        }

        /// <summary>
        /// Returns the stored window pointer at offset 48 moved 128 bytes, but only when that
        /// pointer is set and its eyd bits are not both set.
        /// </summary>
        static unsafe internal CWnd* ehi(CGridCellCombo* pThis)
        {
            uint editWnd = (uint)*(int*)((byte*)pThis + 48);
            if (editWnd != 0 && (eyd((CWnd*)editWnd) & 3u) != 3u)
            {
                return ((CWnd*)(*(int*)((byte*)pThis + 48) + 128));
            }
            return null;
        }

        /// <summary>
        /// Passes the window pointer at offset 48 to ego as an in-place list when one is stored.
        /// </summary>
        static unsafe internal void ehk(CGridCellCombo* pThis)
        {
            uint editWnd = (uint)*(int*)((byte*)pThis + 48);
            if (editWnd != 0)
            {
                ego((CInPlaceList*)editWnd);
            }
        }

        static unsafe internal void ehn(CGridCellCombo* pThis, int bIsEnable)
        {
            *(int*)((byte*)pThis + 76) = bIsEnable;
        }

        /// <summary>
        /// Prefers the handle stored at offset 84 and falls back to GetParent of the window's own
        /// handle; either way eug wraps the handle.
        /// </summary>
        static unsafe internal CWnd* ehp(CWnd* pThis)
        {
            HWND__* hwndParent = *(HWND__**)((byte*)pThis + 84);
            if (hwndParent != null)
            {
                return eug(hwndParent);
            }
            return eug(GetParent(*(HWND__**)((byte*)pThis + 32)));
        }

        /// <summary>
        /// Stores min row, min column, max row, max column at offsets 0, 4, 8 and 12, the order
        /// ehu, ehv and the range overload of ejf read back.
        /// </summary>
        static unsafe internal void eht(CCellRange* pThis, int nMinRow, int nMinCol, int nMaxRow, int nMaxCol)
        {
            *(int*)pThis = nMinRow;
            *(int*)((byte*)pThis + 4) = nMinCol;
            *(int*)((byte*)pThis + 8) = nMaxRow;
            *(int*)((byte*)pThis + 12) = nMaxCol;
        }

        /// <summary>
        /// Valid means all four bounds are non-negative and each min is at most its max; a range of
        /// 0..2 by 3..1 fails on columns.
        /// </summary>
        static unsafe internal int ehu(CCellRange* pThis)
        {
            int minRow = *(int*)pThis;
            int minCol = *(int*)((byte*)pThis + 4);
            int maxRow = *(int*)((byte*)pThis + 8);
            int maxCol = *(int*)((byte*)pThis + 12);

            if (minRow >= 0 && minCol >= 0 && maxRow >= 0
                            && maxCol >= 0 && minRow <= maxRow && minCol <= maxCol)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Bounds are inclusive on both ends: for rows 1..3 and columns 0..0, cell (3, 0) is inside
        /// and (4, 0) is not.
        /// </summary>
        static unsafe internal int ehv(CCellRange* pThis, int row, int col)
        {
            if (row >= *(int*)pThis && row <= *(int*)((byte*)pThis + 8)
                && col >= *(int*)((byte*)pThis + 4) && col <= *(int*)((byte*)pThis + 12))
            {
                return 1;
            }
            return 0;
        }

        static unsafe internal CObject* CreateGridCtrl()
        {
            // Allocates 1124 bytes and constructs the grid with eib and four zero arguments; the
            // block is freed if eib throws.
            CGridCtrl* grid = (CGridCtrl*)@new(1124u);
            bool constructed = false;
            CGridCtrl* result;
            try
            {
                result = grid != null ? eib(grid, 0, 0, 0, 0) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)grid);
                }
            }
            return (CObject*)result;
        }

        static unsafe internal CRuntimeClass* ehy()
        {
            return Module1.faj();
        }

        static unsafe internal void eid(bx* pThis)
        {
            faf((CObArray*)pThis);
        }

        /// <summary>
        /// Calls ezx on the window part first and eih second.
        /// </summary>
        static unsafe internal void eij(CGridCtrl* pThis)
        {
            ezx((CWnd*)pThis);
            eih(pThis);
        }

        /// <summary>
        /// Fills the display info header with the grid's handle, its control ID and code -177, then
        /// sends message 78 to the parent with the ID and the structure's address.
        /// </summary>
        static unsafe internal int eil(CGridCtrl* pThis, tagGV_DISPINFO* pDisplayInfo)
        {
            HWND__* hWnd = *(HWND__**)((byte*)pThis + 32);
            // Returns 0 without writing the structure when the grid's own window is not valid.
            if (IsWindow(hWnd) == 0)
            {
                return 0;
            }
            *(HWND__**)pDisplayInfo = hWnd;
            *(int*)((byte*)pDisplayInfo + 4) = eyk((CWnd*)pThis);
            *(int*)((byte*)pDisplayInfo + 8) = -177;
            CWnd* ptr = ehp((CWnd*)pThis);
            if (ptr != null && IsWindow(*(HWND__**)((byte*)ptr + 32)) != 0)
            {
                uint controlId = (uint)*(int*)((byte*)pDisplayInfo + 4);
                return SendMessageW(*(HWND__**)((byte*)ptr + 32), 78u, controlId, (int)pDisplayInfo);

            }
            return 0;
        }

        static unsafe internal AFX_MSGMAP* GridCtrlGetMessageMap(CGridCtrl* pThis)
        {
            return eio();
        }

        static unsafe internal int eiq(CGridCtrl* pThis, CDC* pDC)
        {
            return 1;
        }

        /// <summary>
        /// Returns 129 by default; when the flag at offset 216 is set and Control is not held, it
        /// returns 131.
        /// </summary>
        static unsafe internal uint eit(CGridCtrl* pThis)
        {
            const int vkControl = 17;
            uint result = 129u;
            if (*(int*)((byte*)pThis + 216) != 0)
            {
                result = ((ushort)(GetKeyState(vkControl) & 0x8000)) == 0 ? (uint)131 : result;
            }
            return result;
        }

        /// <summary>
        /// Acts only when focus moves to another window: it kills the timer whose ID is at offset
        /// 716, zeroes that ID, and resets mode 12 at offset 656 to 0.
        /// </summary>
        static unsafe internal void eiv(CGridCtrl* pThis, CWnd* pWnd)
        {
            HWND__* otherHandle = (pWnd == null) ? null : *(HWND__**)((byte*)pWnd + 32);
            HWND__* ownHandle = (pThis == null) ? null : *(HWND__**)((byte*)pThis + 32);
            if (otherHandle != ownHandle)
            {
                int nScrollTimer = *(int*)((byte*)pThis + 716);
                if (nScrollTimer != 0)
                {
                    KillTimer(*(HWND__**)((byte*)pThis + 32), (uint)nScrollTimer);
                    *(int*)((byte*)pThis + 716) = 0;
                }
                if (*(int*)((byte*)pThis + 656) == 12)
                {
                    *(int*)((byte*)pThis + 656) = 0;
                }
            }
        }

        static unsafe internal void eiy(CGridCtrl* pThis, uint nChar, uint nRepCnt, uint nFlags)
        {
            eyl((CWnd*)pThis);
        }

        /// <summary>
        /// The row count is at offset 268 and the column count at 276; valid indices run from 0 to
        /// count minus 1, so row 5 fails in a grid of 5 rows.
        /// </summary>
        static unsafe internal int ejf(CGridCtrl* pThis, int nRow, int nCol)
        {
            if (nRow >= 0 && nRow < *(int*)((byte*)pThis + 268) && nCol >= 0 && nCol < *(int*)((byte*)pThis + 276))
            {
                return 1;
            }
            return 0;
        }

        static unsafe internal int ejf(CGridCtrl* pThis, CCellID* cell)
        {
            int r = *(int*)cell, c = *(int*)((byte*)cell + 4);

            if (r >= 0 && r < *(int*)((byte*)pThis + 268) && c >= 0 && c < *(int*)((byte*)pThis + 276))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Requires non-negative bounds, min not above max, and both maxima below the counts;
        /// minima need no upper check because they are at most the maxima.
        /// </summary>
        static unsafe internal int ejf(CGridCtrl* pThis, CCellRange* range)
        {
            int minRow = *(int*)range;
            int minCol = *(int*)((byte*)range + 4);
            int maxRow = *(int*)((byte*)range + 8);
            int maxCol = *(int*)((byte*)range + 12);
            if (minRow >= 0 && minCol >= 0 &&
                        maxRow >= 0 &&
                        maxCol >= 0 &&
                        (maxRow < *(int*)((byte*)pThis + 268) && maxCol < *(int*)((byte*)pThis + 276) && minRow <= maxRow && minCol <= maxCol))
            {
                return 1;
            }
            return 0;
        }

        static unsafe internal void ejj(CGridCtrl* pThis)
        {
            // When the flag at offset 200 is set, calls eji from the cell at offsets 272 and 280
            // through the last row and column with 0 and 1.
            if (*(int*)((byte*)pThis + 200) != 0)
            {
                eji(pThis, *(int*)((byte*)pThis + 272), *(int*)((byte*)pThis + 280),
                    *(int*)((byte*)pThis + 268) - 1, *(int*)((byte*)pThis + 276) - 1, 0, 1);
            }
        }

        static unsafe internal void ejn(CGridCtrl* pThis, CCellID* currentCell)
        {
            if (*(int*)((byte*)pThis + 200) != 0)
            {
                // Offset 656 holds the mode; 1 runs ejj, 2 through 4 pass the current cell to ejk,
                // ejl or ejm, and any other value does nothing.
                switch (*(int*)((byte*)pThis + 656) - 1)
                {
                case 0:
                    ejj(pThis);
                    break;
                case 1:
                    ejk(pThis, *currentCell, 0, 1);
                    break;
                case 2:
                    ejl(pThis, *currentCell, 0, 1);
                    break;
                case 3:
                    ejm(pThis, *currentCell, 0, 1);
                    break;
                }
            }
        }

        /// <summary>
        /// The eik call with -100 comes before ejj and the one with -101 after, so ejj runs between
        /// the two with the cells at 684/688 and 700/704.
        /// </summary>
        static unsafe internal void eka(CGridCtrl* pThis)
        {
            eik(pThis, *(int*)((byte*)pThis + 684), *(int*)((byte*)pThis + 688), -100);
            ejj(pThis);
            eik(pThis, *(int*)((byte*)pThis + 700), *(int*)((byte*)pThis + 704), -101);
        }

        /// <summary>
        /// Offset 228 keeps bar 0 in bit 1 and bar 1 in bit 2; nBar 3 covers both, and eyx is
        /// called only when a bit actually changes.
        /// </summary>
        static unsafe internal void ekn(CGridCtrl* pThis, int nBar, int bEnable)
        {
            int* barState = (int*)((byte*)pThis + 228);
            int vertState;
            int horzState;
            if (bEnable != 0)
            {
                horzState = *barState;
                // From a state of 0, enabling with nBar 3 sets bit 1 and then bit 2, giving 3 and
                // two eyx calls; repeating the call changes nothing.
                if ((horzState & 1) <= 0 && (nBar == 0 || nBar == 3))
                {
                    *barState = horzState | 1;
                    eyx((CWnd*)pThis, 0, bEnable);
                }
                vertState = *barState;
                if ((vertState & 2) <= 0 && (nBar == 1 || nBar == 3))
                {
                    *barState = vertState | 2;
                    eyx((CWnd*)pThis, 1, bEnable);
                }
            }
            else
            {
                horzState = *barState;
                if ((horzState & 1) > 0 && (nBar == 0 || nBar == 3))
                {
                    *barState = horzState & -2;
                    eyx((CWnd*)pThis, 0, 0);
                }
                vertState = *barState;
                if ((vertState & 2) > 0 && (nBar == 1 || nBar == 3))
                {
                    *barState = vertState & -3;
                    eyx((CWnd*)pThis, 1, 0);
                }
            }
        }

        static unsafe internal void ekz(bz* pThis)
        {
            faf((CObArray*)pThis);
        }

        /// <summary>
        /// Stores the line setting at offset 168 and then requests a redraw through emb.
        /// </summary>
        static unsafe internal void elx(CGridCtrl* pThis, int nWhichLines)
        {
            *(int*)((byte*)pThis + 168) = nWhichLines;
            emb(pThis);
        }

        /// <summary>
        /// Runs ekl and clears the column set by elz before storing the list-mode flag, then zeroes
        /// offset 204 and redraws.
        /// </summary>
        static unsafe internal void ely(CGridCtrl* pThis, int bEnableListMode)
        {
            ekl(pThis);
            elz(pThis, -1);
            *(int*)((byte*)pThis + 184) = bEnableListMode;
            *(int*)((byte*)pThis + 204) = 0;
            emb(pThis);
        }

        /// <summary>
        /// Both the old and the new column at offset 1084 are passed to emg with row 0, so each
        /// affected column is refreshed; -1 means none.
        /// </summary>
        static unsafe internal void elz(CGridCtrl* pThis, int nCol)
        {
            int oldCol = *(int*)((byte*)pThis + 1084);
            if (oldCol >= 0)
            {
                emg(pThis, 0, oldCol);
            }
            *(int*)((byte*)pThis + 1084) = nCol;
            if (nCol >= 0)
            {
                emg(pThis, 0, nCol);
            }
        }

        static unsafe internal void emb(CGridCtrl* pThis)
        {
            if (pThis != null)
            {
                HWND__* hWnd = *(HWND__**)((byte*)pThis + 32);
                // Invalidates the whole client area only when a window exists and the flag at
                // offset 196 is set.
                if (hWnd != null && *(int*)((byte*)pThis + 196) != 0)
                {
                    InvalidateRect(hWnd, null, 1);
                }
            }
        }

        static unsafe internal int emd(CGridCtrl* pThis, CCellID* cell)
        {
            return emd(pThis, *(int*)cell, *(int*)((byte*)cell + 4));
        }

        /// <summary>
        /// Offset 736 holds lines per wheel step; -1 switches to one posted message per whole
        /// 120-unit notch, using wParam 2 upward and 3 downward.
        /// </summary>
        static unsafe internal int emh(CGridCtrl* pThis, uint nFlags, short zDelta, CPoint pt)
        {
            const uint wmVScroll = 277;
            int scrollLines = *(int*)((byte*)pThis + 736);
            if (scrollLines == -1)
            {
                // Integer division drops partial notches, so zDelta 60 posts nothing and zDelta
                // -240 posts two downward messages.
                int notches = zDelta / 120;
                if (notches > 0)
                {
                    for (int i = 0; i < notches; i++)
                    {
                        PostMessageW(*(HWND__**)((byte*)pThis + 32), wmVScroll, 2, 0);
                    }
                }
                else if (notches < 0)
                {
                    int notchesDown = -notches;
                    for (int i = 0; i < notchesDown; i++)
                    {
                        PostMessageW(*(HWND__**)((byte*)pThis + 32), wmVScroll, 3, 0);
                    }
                }
            }
            else
            {
                // Otherwise lines scale with the delta: zDelta 240 with 3 lines gives 720 / 120 =
                // 6 messages with wParam 0, and a negative result posts wParam 1 instead.
                int lines = zDelta * scrollLines / 120;
                if (lines > 0)
                {
                    for (int i = 0; i < lines; i++)
                    {
                        PostMessageW(*(HWND__**)((byte*)pThis + 32), wmVScroll, 0, 0);
                    }
                }
                else if (lines < 0)
                {
                    int linesDown = -lines;
                    for (int i = 0; i < linesDown; i++)
                    {
                        PostMessageW(*(HWND__**)((byte*)pThis + 32), wmVScroll, 1, 0);
                    }
                }
            }
            return eyl((CWnd*)pThis);
        }

        #endregion Methods
   }

}
