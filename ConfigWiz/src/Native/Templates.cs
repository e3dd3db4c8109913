// Stands for the module's missing native side (the real native code isn't in the repository): the
// decompiler-named native template instances (gcroot<T> slots holding a GCHandle as an int,
// CObArray-based arrays).

internal unsafe struct bx
{
}

internal unsafe struct bz
{
}

internal unsafe struct ca
{
}

internal unsafe struct cz
{
}

internal unsafe struct da
{
}

internal unsafe struct df
{
}

internal unsafe struct dg
{
}

internal unsafe struct eh
{
}

internal unsafe struct hi
{
}

internal unsafe struct hj
{
}

internal unsafe struct ic
{
}

internal unsafe struct ih
{
}

internal unsafe struct il
{
}
internal unsafe struct cc
{
    internal unsafe struct CNode
    {
    }
}
