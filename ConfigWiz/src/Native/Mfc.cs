// Stands for the module's missing native side (the real native code isn't in the repository): the MFC
// classes and records the module uses through pointers. Fields are only those the code uses.

internal unsafe struct CObject
{
}

internal unsafe struct CCmdTarget
{
}

internal unsafe struct CWnd
{
    public HWND__* m_hWnd;
}

internal unsafe struct CDialog
{
}

internal unsafe struct CWinApp
{
}

internal unsafe struct CComboBox
{
}

internal unsafe struct CDC
{
    public HDC__* m_hDC;
}

internal unsafe struct CGdiObject
{
}

internal unsafe struct CFont
{
}

internal unsafe struct CPen
{
}

internal unsafe struct CBrush
{
}

internal unsafe struct CBitmap
{
}

internal unsafe struct CRect
{
}

internal unsafe struct CPoint
{
    public int x;
    public int y;
}

internal unsafe struct CSize
{
    public int cx;
    public int cy;
}

internal unsafe struct CArchive
{
    public int m_nMode;
}

internal unsafe struct CDataExchange
{
}

internal unsafe struct CDumpContext
{
}

internal unsafe struct CRuntimeClass
{
}

internal unsafe struct AFX_MSGMAP
{
}

internal unsafe struct AFX_EXCEPTION_LINK
{
}

internal unsafe struct CObArray
{
}

internal unsafe struct CUIntArray
{
    public uint* m_pData;
    public int m_nSize;
}

internal unsafe struct CPrintInfo
{
}

internal unsafe struct COleDataObject
{
}

internal unsafe struct COleDropTarget
{
}
