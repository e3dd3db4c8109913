// Stands for the module's missing native side (the real native code isn't in the repository): the
// COM support classes _bstr_t (with its Data_t) and _variant_t.
internal unsafe struct _bstr_t
{
    internal unsafe struct Data_t
    {
    }
}

internal unsafe struct _variant_t
{
}
