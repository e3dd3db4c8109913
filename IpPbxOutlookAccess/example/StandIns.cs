// Stands in for Windows COM's standard Global Interface Table (ole32's StdGlobalInterfaceTable) when the e-mail
// client link runs in one process under Mono: a table of cookies for the objects registered in it.
using System;
using System.Collections.Generic;
using IpPbx.Client.Helpers;

namespace OutlookAccessLib.StandIn
{
    public class StandInGlobalInterfaceTable : IGlobalInterfaceTable
    {
        private static readonly Dictionary<uint, object> Table = new Dictionary<uint, object>();
        private static uint lastCookie;

        public static readonly Guid Clsid = new Guid("00000323-0000-0000-c000-000000000046");

        public uint RegisterInterfaceInGlobal(object pUnk, Guid riid)
        {
            lock (Table) { Table[++lastCookie] = pUnk; return lastCookie; }
        }

        public void RevokeInterfaceFromGlobal(uint dwCookie)
        {
            lock (Table) Table.Remove(dwCookie);
        }

        public object GetInterfaceFromGlobal(uint dwCookie, Guid riid)
        {
            lock (Table)
            {
                if (Table.TryGetValue(dwCookie, out object o)) return o;
            }
            throw new System.Runtime.InteropServices.COMException("Unknown cookie", unchecked((int)0x80070057));
        }
    }

}
