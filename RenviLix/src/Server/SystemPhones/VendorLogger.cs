/*
 * Passes trace messages from vendor provisioning builders on to the server's trace at the matching
 * level. When verbose tracing is on, it also queues generated provisioning files to be written
 * under the product's trace folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using IpPbx.DCF.Provisioning.Model;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using RenviLix.RestServices;

namespace RenviLix.Server.SystemPhones
{
    internal class VendorLogger : ILog
    {
        private STraceInfo _traceInfo;
        readonly string m_provisioningFilePath;

        internal VendorLogger(STraceInfo traceSwitch)
        {
            _traceInfo = traceSwitch;
            var productName = SResourceManager.Localize(SStringResources.ProductName);
            // The path is CommonApplicationData, then the localized product name, then Traces,
            // joined with backslashes and ending in one, so a file name can be appended directly.
            m_provisioningFilePath = $@"{Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)}\{productName}\Traces\";
        }

        public void Trace(TraceLevel level, string method, string line, params object[] args)
        {
            // Levels other than these four, such as Off, are dropped silently.
            switch (level)
            {
                case TraceLevel.Error:
                    _traceInfo.TraceError(method, line, args);
                    break;
                case TraceLevel.Info:
                    _traceInfo.TraceInfo(method, line, args);
                    break;
                case TraceLevel.Verbose:
                    _traceInfo.TraceVerbose(method, line, args);
                    break;
                case TraceLevel.Warning:
                    _traceInfo.TraceWarning(method, line, args);
                    break;
            }
        }

        public void Trace(MemoryStream stream, DeviceContext deviceContext)
        {
            // When verbose tracing is off, the caller's stream is closed here. Otherwise the
            // stream is handed to the file logger queue and not closed here.
            if (!_traceInfo.TraceSwitch.TraceVerbose)
            {
                stream.Close();
                return;
            }

            var macAddress = deviceContext.MacAddress.Replace(":", "");
            var fileTime = DateTime.Now.ToString("yyyyMMdd-HHmmss");
            var templateFileName = deviceContext.TemplateFileName;
            // The name joins "Provisioning", the MAC without colons, the local time as
            // yyyyMMdd-HHmmss and the template file name, with hyphens between the last three
            // parts.
            var fileName = "Provisioning" + macAddress + "-" + fileTime + "-" + templateFileName;

            var loggerItem = new LoggerItem
            {
                m_fileName = fileName,
                m_filePath = m_provisioningFilePath,
                m_memoryStream = stream
            };

            ProvisioningFileLogger.Instance.Enqueue(loggerItem);
        }
    }
}
