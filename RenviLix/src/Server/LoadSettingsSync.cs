using Settings = RenviLix.Properties.Settings;

namespace RenviLix.Server
{
    /// <summary>
    /// Serialises creation of the shared Settings instance across threads.
    /// </summary>
    public class LoadSettingsSync
    {
        /// <summary>
        /// A string literal is interned, so any other code locking on the same literal shares this
        /// lock.
        /// </summary>
        static object mutex = "LoadSettingsSync";
        static public object Mutex
        {
            get
            {
                return mutex;
            }
        }

        // Don't use this settings in other module, we need an own copy for locking
        internal static Settings Settings = null;

        /// <summary>
        /// Call early on a single thread so that the Settings instance exists before concurrent
        /// callers arrive.
        /// </summary>
        public static void Init()
        {
            // First call must be done in single threaded environment, use Init() to forece a call at a specific point
            GetWSLibSettings();
        }
        public static Settings GetWSLibSettings()
        {
            // Creating an instance of Settings at the same time by multiple threads can cause a deadlock inside Setting.Settings.Instance 
            // (SettingsBase.Properties can return null even without race condition)
            System.Threading.Monitor.Enter(mutex);
            // The lock is held on every call, not only the first, so later reads also serialise.
            try
            {
                if (Settings == null)
                    Settings = new Settings();
                return Settings;
            }
            finally
            {
                System.Threading.Monitor.Exit(mutex);
            }
        }

    }
}
