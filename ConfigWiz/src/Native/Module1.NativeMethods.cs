// Stands for the module's missing native side (the real native code isn't in the repository): the
// Win32 functions (user32, gdi32, crypt32, oleaut32) Module1 calls, declared where the code calls
// them. Handles stored as int/uint follow the code's 32-bit layout.
using System.Runtime.InteropServices;

namespace ConfigWiz
{
    internal unsafe partial class Module1
    {
        // ---- user32 ----
        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        internal static extern int SendMessageW(HWND__* hWnd, uint msg, uint wParam, int lParam);
        /// <summary>
        /// EntryPoint binds this int-handle overload to the same SendMessageW export as the HWND__*
        /// one above. Only the type of the handle differs.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        internal static extern int SendMessageW(int hWnd, uint msg, uint wParam, int lParam);
        /// <summary>
        /// PostMessageW queues the message and returns without waiting for it to be handled. A
        /// nonzero result means it was queued.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int PostMessageW(HWND__* hWnd, uint msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        internal static extern HWND__* GetParent(HWND__* hWnd);
        [DllImport("user32.dll")]
        internal static extern int IsWindow(HWND__* hWnd);
        /// <summary>
        /// The result reflects the window's prior state: nonzero if it had been disabled. It does
        /// not say whether the call worked.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int EnableWindow(int hWnd, int bEnable);
        /// <summary>
        /// A negative result means the key is down, because the high bit of the short is set. The
        /// low bit holds the toggle state.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern short GetKeyState(int nVirtKey);
        /// <summary>
        /// In a message loop TranslateMessage comes before DispatchMessageW, so key-down messages
        /// produce their character messages.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int TranslateMessage(tagMSG* lpMsg);
        [DllImport("user32.dll")]
        internal static extern int DispatchMessageW(tagMSG* lpMsg);
        [DllImport("user32.dll")]
        internal static extern void* SetCursor(void* hCursor);
        [DllImport("user32.dll")]
        internal static extern void* LoadCursorW(void* hInstance, char* lpCursorName);
        /// <summary>
        /// lpBitmapName as uint carries an integer resource ID in the 32-bit pointer slot rather
        /// than a string.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern void* LoadBitmapW(void* hInstance, uint lpBitmapName);
        [DllImport("user32.dll")]
        internal static extern int KillTimer(HWND__* hWnd, uint uIDEvent);
        /// <summary>
        /// A null lpRect invalidates the whole client area.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int InvalidateRect(HWND__* hWnd, tagRECT* lpRect, int bErase);
        [DllImport("user32.dll")]
        internal static extern HWND__* GetCapture();
        [DllImport("user32.dll")]
        internal static extern int ReleaseCapture();
        [DllImport("user32.dll")]
        internal static extern int FrameRect(HDC__* hDC, tagRECT* lprc, HBRUSH__* hbr);
        [DllImport("user32.dll")]
        internal static extern int FillRect(HDC__* hDC, tagRECT* lprc, HBRUSH__* hbr);
        [DllImport("user32.dll")]
        internal static extern int DrawTextW(HDC__* hdc, char* lpchText, int cchText, tagRECT* lprc, uint format);
        [DllImport("user32.dll")]
        internal static extern int DrawTextExW(HDC__* hdc, char* lpchText, int cchText, tagRECT* lprc, uint format, tagDRAWTEXTPARAMS* lpdtp);
        /// <summary>
        /// The result packs the drawn width in its low word and the height in its high word.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int TabbedTextOutW(HDC__* hdc, int x, int y, char* lpString, int chCount, int nTabPositions, int* lpnTabStopPositions, int nTabOrigin);

        // ---- gdi32 ----
        [DllImport("gdi32.dll")]
        internal static extern int TextOutW(HDC__* hdc, int x, int y, char* lpString, int c);
        [DllImport("gdi32.dll")]
        internal static extern int ExtTextOutW(HDC__* hdc, int x, int y, uint options, tagRECT* lprect, char* lpString, uint c, int* lpDx);
        [DllImport("gdi32.dll")]
        internal static extern int Escape(HDC__* hdc, int iEscape, int cjIn, sbyte* pvIn, void* pvOut);
        [DllImport("gdi32.dll")]
        internal static extern int RectVisible(HDC__* hdc, tagRECT* lprect);
        [DllImport("gdi32.dll")]
        internal static extern int PtVisible(HDC__* hdc, int x, int y);
        /// <summary>
        /// color is a COLORREF laid out as 0x00BBGGRR, so pure red is 0x000000FF. The returned pen
        /// must be released with DeleteObject.
        /// </summary>
        [DllImport("gdi32.dll")]
        internal static extern void* CreatePen(int iStyle, int cWidth, uint color);

        // ---- crypt32 ----
        [DllImport("crypt32.dll")]
        internal static extern int CertFreeCertificateContext(uint pCertContext);
        /// <summary>
        /// Each duplicate raises the context's reference count and needs its own
        /// CertFreeCertificateContext.
        /// </summary>
        [DllImport("crypt32.dll")]
        internal static extern int CertDuplicateCertificateContext(int pCertContext);
        /// <summary>
        /// Start with a null pPrevCertContext. Each call frees the context passed in, and null
        /// comes back after the last certificate.
        /// </summary>
        [DllImport("crypt32.dll")]
        internal static extern _CERT_CONTEXT* CertEnumCertificatesInStore(uint hCertStore, _CERT_CONTEXT* pPrevCertContext);

        // ---- oleaut32 ----
        [DllImport("oleaut32.dll")]
        internal static extern char* SysAllocString(char* psz);
        /// <summary>
        /// len counts bytes, and they are copied without any character conversion.
        /// </summary>
        [DllImport("oleaut32.dll")]
        internal static extern char* SysAllocStringByteLen(sbyte* psz, uint len);
        [DllImport("oleaut32.dll")]
        internal static extern void SysFreeString(uint bstrString);
        [DllImport("oleaut32.dll")]
        internal static extern uint SysStringByteLen(char* bstr);
        [DllImport("oleaut32.dll")]
        internal static extern int VariantClear(tagVARIANT* pvarg);
    }
}
