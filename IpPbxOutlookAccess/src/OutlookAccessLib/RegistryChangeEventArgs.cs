/*
 * Event data naming the RegistryChangeMonitor that raised it, with a settable Exception and a
 * settable Stop flag.
 */
namespace OutlookAccessLib
{
    using System;

    public class RegistryChangeEventArgs : EventArgs
    {
        public RegistryChangeEventArgs(RegistryChangeMonitor monitor)
        {
            Monitor = monitor;
        }

        public RegistryChangeMonitor Monitor { get; }

        public Exception Exception { get; set; }

        public bool Stop { get; set; }
    }
}
