/*
 * Lazily creates one shared Settings instance under a lock, so concurrent callers such as the
 * background worker get the same object.
 */
using ConfigDataStoreService.Properties;

namespace ConfigDataStoreService
{
    internal class LoadSettingsSync
    {
        private static readonly object SyncRoot = new object();
        private static Settings _settings = null;

        public static Settings GetSettings()
        {            
            lock (SyncRoot)
            {
                if (_settings == null)
                {
                    _settings = new Settings();
                }
                return _settings;
            }
        }
    }
}
