// Stands for the module's missing native side (the real native code isn't in the repository): the
// native MFC grid control's classes and records. Fields are only those the code uses.

internal unsafe struct CGridCtrl
{
    public int m_nRows;
    public int m_nCols;
    public int m_nFixedRows;
    public int m_nRowsPerScreen;
    public int m_MouseMode;
    public int m_nHeaderHeight;
    public int m_nFooterHeight;
    public int m_nLeftMargin;
    public int m_nRightMargin;
    public int m_nTopMargin;
    public int m_nBottomMargin;
    public int m_nGap;
    public CFont m_PrinterFont;
}

internal unsafe struct CGridCellBase
{
}

internal unsafe struct CGridCell
{
}

internal unsafe struct CGridDefaultCell
{
}

internal unsafe struct CGridCellCombo
{
}

internal unsafe struct CInPlaceEdit
{
    public int m_bExitOnArrows;
    public int m_nChar;
}

internal unsafe struct CInPlaceList
{
}

internal unsafe struct CComboEdit
{
}

internal unsafe struct CTitleTip
{
    public int m_bCreated;
}

internal unsafe struct CGridDropTarget
{
    public CGridCtrl* m_pGridCtrl;
    public int m_bRegistered;
}

internal unsafe struct CCellID
{
    public int row;
    public int col;
}

internal unsafe struct CCellRange
{
}

internal unsafe struct _GV_ITEM
{
}

internal unsafe struct tagGV_DISPINFO
{
}
