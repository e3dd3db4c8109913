// Stands for the module's missing native side (the real native code isn't in the repository): the
// Win32 and COM records the module uses through pointers. Fields are only those the code uses.

internal unsafe struct tagRECT
{
}

internal unsafe struct tagMSG
{
    public uint message;
}

internal unsafe struct tagLOGFONTW
{
}

internal unsafe struct tagCREATESTRUCTW
{
}

internal unsafe struct tagDRAWTEXTPARAMS
{
}

internal unsafe struct HWND__
{
}

internal unsafe struct HDC__
{
}

internal unsafe struct HBRUSH__
{
}

internal unsafe struct _CERT_CONTEXT
{
}

internal unsafe struct tagVARIANT
{
}
