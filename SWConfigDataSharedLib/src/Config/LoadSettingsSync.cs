using SWConfigDataSharedLib.Properties;

namespace SWConfigDataSharedLib.Config
{
    /// <summary>
    /// Creates the library's settings on the calling thread: a host calls <see cref="Init"/>
    /// early, on one thread, before tracing and localisation read them.
    /// </summary>
    public static class LoadSettingsSync
    {
        public static void Init()
        {
            Settings unused = Settings.Default;
        }
    }
}
