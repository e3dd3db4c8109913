/*
 * Number-format choices as plain ints; PubCLMgrNumberStyle repeats these values and adds
 * FullPublic.
 */
namespace IpPbx.Client.Interfaces
{
    public enum PreferredNumberStyle
    {
        Full = 0,
        Plain = 1,
        Canonical = 2
    }
}
