/*
 * Supplies ServerConnectionSettings through a single parameterless GetSettings call.
 */
namespace RenviLix.Server.Config
{
    public interface IServerConnectionSettingsProvider
    {
        ServerConnectionSettings GetSettings();
    }
}
