/*
 * Defines an internal class whose only member is an empty parameterless constructor, holding no
 * state.
 */
using System.DirectoryServices; 
using IpPbx.CDSLib;
using System.Security.Cryptography; 
using System.Security.Principal; 
namespace IpPbx.CDSLib
{
    internal class DefaultAdminProfiles
    {
        public DefaultAdminProfiles()
        {
        }
    }
}
