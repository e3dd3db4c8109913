/*
 * Keeps one Configuration object for the process, stored as JSON under the user's local
 * application data folder. The static constructor builds the path, creates the folder and, if
 * needed, a file holding the default values, and then loads it into Configuration. Save writes the
 * in-memory Configuration back to that file, and Reload replaces it with the file's contents. If
 * the folder cannot be created or the first save fails, loading is skipped and the defaults stay
 * in memory.
 */
using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;

namespace NorvoLor
{
    public static class ConfigMgr
    {
        private static readonly string CONFIG_FILE_PATH;
        private static readonly string CONFIG_FOLDER;
        private static readonly string CONFIG_FILE;

        public static Configuration Configuration { get; set; }

        static ConfigMgr()
        {
            CONFIG_FOLDER = "Velvodex/VelvodexMeeting";
            CONFIG_FILE = "config.cfg";

            Configuration = new Configuration();
            // For example, LocalApplicationData joined with "Velvodex/VelvodexMeeting" and then
            // "config.cfg".
            CONFIG_FILE_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Path.Combine(CONFIG_FOLDER, CONFIG_FILE));
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), CONFIG_FOLDER);

            // Creating folder for config file if it does not exist
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                    Trace.TraceInformation("Created folder for config file at " + path);
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Could not create folder for config file at " + path + ": " + ex.Message);
                    // Returning here leaves the defaults from the Configuration constructor in
                    // place, and nothing is read from disk.
                    return;
                }
            }

            // Creating config file if it doesn't exist
            if (!File.Exists(CONFIG_FILE_PATH))
            {
                Trace.TraceInformation("Config file does not exist, creating new one...");
                // Save writes the default Configuration created above, so the file exists before
                // Load reads it.
                if (Save())
                {
                    Trace.TraceInformation("New file created at " + CONFIG_FILE_PATH);
                }
                else
                {
                    Trace.TraceError("Could not create new config file.");
                    return;
                }
            }

            // Read config file for the first time
            Load();
        }

        public static bool Save()
        {
            try
            {
                string json = JsonConvert.SerializeObject(Configuration);
                File.WriteAllText(CONFIG_FILE_PATH, json);
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Could not write config file: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Read and parse errors are not caught here, so during the static constructor they surface
        /// when ConfigMgr is first used.
        /// </summary>
        private static void Load()
        {
            string json = File.ReadAllText(CONFIG_FILE_PATH);
            Trace.TraceInformation("Read config file: " + json);
            // Newtonsoft.Json calls the parameterless constructor first, so properties missing
            // from the JSON keep their defaults.
            Configuration = JsonConvert.DeserializeObject<Configuration>(json);
        }

        public static bool Reload()
        {
            // When the file is missing, Configuration is left unchanged and false is returned.
            if (!File.Exists(CONFIG_FILE_PATH)) return false;
            Load();
            return true;
        }
    }

    public class Configuration
    {
        public Configuration()
        {
            this.DeviceId = string.Empty;
            this.LoginUrl = "iam1.login.example";
            this.MeetingUrl = "https://meeting.example/";
            this.InfoShortcutUrl = "https://www.product.example/meeting";
        }

        public string DeviceId { get; set; }

        public string LoginUrl { get; set; }

        public string MeetingUrl { get; set; }

        public string InfoShortcutUrl { get; set; }
    }
}
