/*
 * Writes an expected schema version into the settings section of the IpPbxCDSService config file
 * beside the running executable. WriteExpectedDatabaseVersion loads the XML, edits the matching
 * setting's value element in memory, and saves only when that setting was found. Loading and
 * saving resolve the path through the same helper, so both touch the same file. Exceptions are
 * traced rather than thrown.
 */
using SWConfigDataSharedLib.Tracing;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace ZenmeDor.UpdateDACFx
{
    internal class ConfigFile
    {
        private static STraceInfo _classTrace = new STraceInfo(TraceModules.UpdateLib, typeof(ConfigFile));

        /// <summary>
        /// Name of configuration file for IpPbxCDSService
        /// </summary>
        private const string CdsConfigFileName = "IpPbxCDSService.exe.config";

        internal bool SetWebServiceLibSetting(XDocument xmlFile, string name, string value)
        {
            // Matches the setting by its Name attribute, ignoring case for both the attribute name
            // and its value; the first match wins, and s is null when none match.
            XElement s = xmlFile.Elements("configuration").Elements("applicationSettings").Elements("RenviLix.Properties.Settings")
                        .Elements("setting").Attributes().Where(x =>
                                    string.Compare(x.Name.LocalName, "Name", StringComparison.OrdinalIgnoreCase) == 0 &&
                                    string.Compare(x.Value, name, StringComparison.OrdinalIgnoreCase) == 0)
                        .Select(x => x.Parent).FirstOrDefault();

            XElement v = s?.Elements("value").FirstOrDefault();

            // Returns false when the setting or its value child is missing, leaving the document
            // unchanged.
            if (v != null)
            {
                v.SetValue(value);
                return true;
            }
            return false;

        }

        private FileInfo GetCdsConfigFileInfo()
        {
            string location = Assembly.GetEntryAssembly()?.Location;
            // With no entry assembly location, the bare file name resolves against the current
            // working directory.
            if (string.IsNullOrEmpty(location))
                return new FileInfo(CdsConfigFileName);
            
            // Keeps everything before the last backslash, which is the folder of the entry
            // executable.
            location = location.Substring(0, location.LastIndexOf("\\", StringComparison.OrdinalIgnoreCase));
            return new FileInfo(Path.Combine(location, CdsConfigFileName));
        }

        internal XDocument GetIpPbxCdsServiceConfig()
        {
            FileInfo fi = GetCdsConfigFileInfo();
            return XDocument.Load(fi.FullName);
        }

        internal void SaveIpPbxCdsServiceConfig(XDocument xmlFile)
        {
            FileInfo fi = GetCdsConfigFileInfo();
            xmlFile.Save(fi.FullName);
        }

        internal static void WriteExpectedDatabaseVersion(Version version)
        {
            try
            {
                ConfigFile dc = new ConfigFile();
                XDocument xd = dc.GetIpPbxCdsServiceConfig();
                bool b = dc.SetWebServiceLibSetting(xd, "ExpectedSchemaVersion", version.ToString());
                // Saving only on success leaves the file on disk untouched when the setting is
                // absent.
                if (b)
                    dc.SaveIpPbxCdsServiceConfig(xd);

                _classTrace.Trace("WriteExpectedDatabaseVersion", $"{version} succeeded: {b}");
            }
            catch (Exception ex)
            {
                _classTrace.TraceError("WriteExpectedDatabaseVersion", "Failed: " + ex.Message);
                _classTrace.TraceException(ex, true);
            }
        }
    }

}
