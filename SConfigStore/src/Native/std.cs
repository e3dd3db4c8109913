// Stands for the module's missing native side: the two C++ standard library records that
// Module1.ReleaseContainer uses. The code uses none of their fields; ei starts with its
// _Container_base12 part, since ReleaseContainer casts an ei pointer to that base.
namespace std
{
    internal unsafe struct _Container_base12
    {
    }

    internal unsafe struct ei
    {
        public _Container_base12 Base;
    }
}
