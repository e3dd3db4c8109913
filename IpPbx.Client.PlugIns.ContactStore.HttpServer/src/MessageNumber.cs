/*
 * Names the messages a page can show; None, value 0, means no message.
 */
namespace IpPbx.Client.PlugIns.ContactStore.HttpServer
{
    public enum MessageNumber
    {
        None = 0,
        PluginActionResultFailure,
        SearchFailed,
		SettingsSaveError,
        SettingsLoadError,
        GeneralError,
        MethodCallFailed,
        DatevCallDataTransferWarning
    }
}
