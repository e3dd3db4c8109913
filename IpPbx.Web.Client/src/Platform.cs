/*
 * Names the platform kind that Resource hands to its composer, numbered from 1.
 */
namespace IpPbx.Web.Client
{
    public enum Platform
    {
        IpPbx = 1,
        Cirrus = 2
    }
}
