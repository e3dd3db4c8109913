/*
 * Declares an internal class that holds no state and has only an empty constructor.
 */
using System.Security.Cryptography;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix
{
    internal class ChangedDataDataContext
    {
        public ChangedDataDataContext()
        {
        }
    }
}
