namespace SWConfigDataSharedLib.Common
{
    /// <summary>
    /// Names this library's assembly: the services report its version (as "IppbxCDSSharedLib")
    /// through typeof(ClientDataKey). No caller uses a member of it.
    /// </summary>
    public sealed class ClientDataKey
    {
    }
}
