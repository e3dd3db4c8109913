using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Security
{
    /// <summary>
    /// The header argument of the fax server's facade (ISWSCDSFacade): the first parameter of
    /// its calls. No caller fills or reads a member of it, so it carries nothing yet.
    /// </summary>
    [DataContract]
    public partial class IpPbxFaxSoapHeader
    {
    }
}
