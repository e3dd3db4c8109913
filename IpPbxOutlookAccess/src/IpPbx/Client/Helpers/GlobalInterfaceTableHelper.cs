/*
 * Wraps the standard COM Global Interface Table so that an interface pointer registered in one
 * apartment can be fetched from another. Each call creates its own table object through
 * ComHelper.CreateInstance, does one operation and releases the table in a finally block, so
 * nothing is cached between calls. A cookie from RegisterInterface stays usable with GetInterface
 * until RevokeInterface is called with it.
 */
using System;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Helpers
{
    public static class GlobalInterfaceTableHelper
    {
        private static readonly Guid CLSID_StdGlobalInterfaceTable = new Guid("00000323-0000-0000-c000-000000000046");

        private static IGlobalInterfaceTable GetGit()
        {
            return (IGlobalInterfaceTable)ComHelper.CreateInstance(CLSID_StdGlobalInterfaceTable);
        }

        public static uint RegisterInterface(object pUnk, Guid riid )
        {
            var git = GetGit();
            try
            {
                return git.RegisterInterfaceInGlobal(pUnk, riid);
            }
            finally
            {
                ComHelper.ReleaseComObject(git);
            }
        }
        public static void RevokeInterface( uint cookie )
        {
            var git = GetGit();
            try 
            {  
                git.RevokeInterfaceFromGlobal(cookie);
            }
            finally
            {
                ComHelper.ReleaseComObject(git);
            }
        }
        public static TInterface GetInterface<TInterface>( uint cookie )
        {
            var git = GetGit();
            try
            {
                // The requested IID is TInterface's GUID, so TInterface should be a COM interface
                // type declared with that interface's IID.
                return (TInterface)git.GetInterfaceFromGlobal(cookie, typeof(TInterface).GUID);
            }
            finally
            {
                ComHelper.ReleaseComObject(git);
            }
        }
    }
}
