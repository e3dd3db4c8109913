using System;

namespace IpPbx.Client.PlugIns.ContactStore.Common.Plugin
{
    /// <summary>
    /// Result of a plug-in method called through the web server; the pages show it.
    /// </summary>
    [Serializable]
    public class PluginMethodResult
    {
        public PluginMethodResult()
        {
            ActionName = string.Empty;
            Message = string.Empty;
        }

        public PluginMethodResult(string actionName, bool success, int resultCode, string message)
        {
            ActionName = actionName ?? string.Empty;
            Success = success;
            ResultCode = resultCode;
            Message = message ?? string.Empty;
        }

        public string ActionName { get; set; }

        public bool Success { get; set; }

        public int ResultCode { get; set; }

        public string Message { get; set; }
    }
}
