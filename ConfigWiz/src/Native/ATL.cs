// Stands for the module's missing native side (the real native code isn't in the repository): the
// ATL CString instances and msclr marshal-context buffer the module uses through pointers.
namespace ATL
{
    internal unsafe struct bw
    {
    }

    internal unsafe struct ct
    {
    }
}

namespace msclr.interop.details
{
    internal unsafe struct gy
    {
    }
}
