/*
 * Delegate type for registry change notifications, receiving the sender and the event arguments.
 */
using Microsoft.Win32;
using System.Runtime.ConstrainedExecution;

namespace OutlookAccessLib
{
    public delegate void RegistryChangeEventHandler(object sender, RegistryChangeEventArgs e);
}
