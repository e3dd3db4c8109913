using System;
using System.Threading;
using System.Windows;

namespace NorvoLor
{
    /// <summary>
    /// Helper class to provide methodes to invoke actions on the UI thread.
    /// </summary>
    internal static class UIThreadHelper
    {
        /// <summary>
        /// Runs a function in STA-Thread.
        /// </summary>
        /// <typeparam name="TResult">The type of result to return.</typeparam>
        /// <param name="func">A function delegate to run in an STA thread.</param>
        /// <returns>The function result</returns>
        public static TResult RunInUIThread<TResult>(Func<TResult> func)
        {
            TResult result = default(TResult);
            // Each call gets its own STA thread, as WPF windows need. Join makes the call
            // synchronous, so result is read only after func has finished.
            Thread newThread = new Thread(() => { result = func(); });

            newThread.SetApartmentState(ApartmentState.STA);
            newThread.Start();
            newThread.Join();

            return result;
        }
    }
}
