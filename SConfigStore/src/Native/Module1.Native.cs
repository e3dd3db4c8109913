// Stands for the module's missing native side: the two native functions that Module1 calls,
// akgb (CMObject copy-assign) and akkj (container release).
internal unsafe partial class Module1
{
    /// <summary>
    /// Copies the CMObject part of r into o and returns o.
    /// </summary>
    internal static CMObject * akgb(CMObject * o, CMObject * r)
    {
        *o = *r;
        return o;
    }
    /// <summary>
    /// Releases the container c. _Container_base12 holds nothing the code uses, so there is
    /// nothing to free.
    /// </summary>
    internal static void akkj(std._Container_base12 * c)
    {
    }
}
