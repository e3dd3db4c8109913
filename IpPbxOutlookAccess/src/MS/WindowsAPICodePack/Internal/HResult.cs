/*
 * Named HRESULT codes. The failure values have the high bit set, so they need unchecked casts to
 * fit in an int.
 */
namespace MS.WindowsAPICodePack.Internal
{
    public enum HResult
    {
        Ok = 0x00000000,
        False = 0x00000001,
        InvalidArguments = unchecked((int)0x80070057),
        NoInterface = unchecked((int)0x80004002),
        Fail = unchecked((int)0x80004005)
    }
}
