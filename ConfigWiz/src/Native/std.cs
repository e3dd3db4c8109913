// Stands for the module's missing native side (the real native code isn't in the repository): the
// C++ standard library instances (decompiler-named) the module uses through pointers.
namespace std
{
    /// <summary>
    /// These structs declare no fields, so no member can be read through a pointer to them, and
    /// each has a sizeof of 1 in C#.
    /// </summary>
    internal unsafe struct _Container_base12
    {
    }

    internal unsafe struct _Iterator_base12
    {
    }

    /// <summary>
    /// crf takes _Nonscalar_ptr_iterator_tag by value. Being empty, it carries no data and only
    /// fixes the parameter's type.
    /// </summary>
    internal unsafe struct _Nonscalar_ptr_iterator_tag
    {
    }

    internal unsafe struct _Scalar_ptr_iterator_tag
    {
    }

    internal unsafe struct al
    {
    }

    internal unsafe struct bo
    {
    }

    internal unsafe struct bp
    {
    }

    internal unsafe struct bu
    {
    }

    internal unsafe struct bv
    {
    }

    internal unsafe struct eb
    {
    }

    internal unsafe struct ec
    {
    }

    internal unsafe struct ee
    {
    }

    internal unsafe struct eg
    {
    }

    internal unsafe struct ei
    {
    }

    internal unsafe struct ej
    {
    }

    internal unsafe struct ek
    {
    }

    internal unsafe struct error_category
    {
    }

    /// <summary>
    /// error_code and error_condition hold no fields either, so no value can be read from them.
    /// </summary>
    internal unsafe struct error_code
    {
    }

    internal unsafe struct error_condition
    {
    }

    internal unsafe struct ez
    {
    }

    internal unsafe struct fa
    {
    }

    internal unsafe struct fb
    {
    }

    internal unsafe struct hm
    {
    }

    internal unsafe struct hn
    {
    }

    internal unsafe struct ho
    {
    }

    internal unsafe struct hs
    {
    }

    internal unsafe struct ht
    {
    }

    internal unsafe struct hu
    {
    }
}
