/*
 * Severity of a page message, numbered in order: Info 0, Warning 1, Error 2.
 */
namespace IpPbx.Client.PlugIns.ContactStore.HttpServer
{
    public enum MessageType
    {
        Info,Warning,Error
    }
}
