using System;

namespace OutlookAccessLib
{
    /// <summary>
    /// Scope around object-model calls that touch addresses: it records that the e-mail client's security
    /// prompts are to be held off for the scope (as the client's trusted add-in state does) and tells the loops
    /// inside it when the client has gone away (outlookHasClosed), so a long walk stops early.
    /// </summary>
    public sealed class OutlookSecurityManager : IDisposable
    {
        [ThreadStatic] private static int activeScopes;

        /// <summary>Whether prompts are held off in the current thread.</summary>
        public static bool PromptsDisabled => activeScopes > 0;

        private readonly bool disableWarnings;
        private bool disposed;

        public OutlookSecurityManager(bool disableWarnings)
        {
            this.disableWarnings = disableWarnings;
            if (disableWarnings) activeScopes++;
        }

        private DateTime lastCheck = DateTime.MinValue;
        private bool hasClosed;

        /// <summary>
        /// True once the e-mail client is no longer running; looked up at most once a second, as loops poll it
        /// per entry.
        /// </summary>
        public bool outlookHasClosed
        {
            get
            {
                if (!hasClosed && DateTime.UtcNow - lastCheck > TimeSpan.FromSeconds(1))
                {
                    lastCheck = DateTime.UtcNow;
                    hasClosed = !OutlookAccessProvider.IsOutlookRunning();
                }
                return hasClosed;
            }
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            if (disableWarnings) activeScopes--;
        }
    }
}
