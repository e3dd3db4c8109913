/*
 * Unsigned number-format codes; 0 to 2 match PreferredNumberStyle, and FullPublic is added at 3.
 */
namespace IpPbx.Client.Interfaces
{
    public enum PubCLMgrNumberStyle : uint
    {
        Full = 0,
        Plain = 1,
        Canonical = 2,
        FullPublic = 3
    }
}
