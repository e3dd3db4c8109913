/*
 * Provides COM failure HRESULTs as ints; the unchecked casts turn the high-bit hex values into
 * negative numbers.
 */
namespace IpPbxPresMgr.Config
{
    internal class Hresult
    {
        public static int E_FAIL { get { return unchecked((int)0x80004005); } }
        public static int E_INVALIDARG { get { return unchecked((int)0x80070057); } }
    }
}
